/*
 * Tests job editing on the job screens, the signed-in user's own jobs and that user's job events,
 * driven through the controllers with rows written straight into the test database.
 * AdminJobAndAnotherUser gives the common start: two users created through UserController and job
 * 1 of company 1 owned by the first. Changes made in place are checked by reading the Job row back
 * with SQL. Several tests also check refusals: an unknown user, a malformed value, and jobs or
 * lookups of another company.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.JobEvent;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Web.ViewModels.User;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job edit on the job search and the signed-in user's job events.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>The signed-in "admin" and another user; the job 1 of company 1 is admin's.</summary>
        private int[] AdminJobAndAnotherUser()
        {
            // The data layer's user service is taken from the kernel before any users are created.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // The UserId of each Create answer is read. The returned array holds admin at index 0
            // and the other user at index 1.
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            int other = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            // Job 1 belongs to admin in company 1, with document plan.pdf; the tests refer to it
            // by id 1.
            _database.Execute("INSERT INTO Job (JobId, CompanyId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 1, " + admin + ", 7, 1, 'plan.pdf', '2026-11-02 09:00:00')");
            return new[] { admin, other };
        }

        [Fact]
        public void MyJobIsShownFromItsPrecompiledViewWithTheControllersModel()
        {
            AdminJobAndAnotherUser();
            var myJobs = Controller<MyJobsController>();

            var model = (BrareTra.RALNOTEC.Web.ViewModels.MyJobs.EditViewModel)((ViewResult)myJobs.Edit(1)).Model;
            // The precompiled Razor views of the web assembly are loaded, so the check covers that
            // the view exists and that its page type takes the controller's model type.
            var engine = new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(MyJobsController).Assembly);

            Assert.Equal("plan.pdf", model.DocumentName);
            Assert.True(engine.Exists("~/Views/MyJobs/Edit.cshtml"));
            Assert.IsAssignableFrom<WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.MyJobs.EditViewModel>>(engine.CreateInstance("~/Views/MyJobs/Edit.cshtml"));
            // No job 2 exists in this test, and Edit throws instead of answering not found.
            Assert.Throws<ArgumentOutOfRangeException>(() => myJobs.Edit(2));
        }

        [Fact]
        public void OwnJobsAreListedPrintedBetweenTheDatesOfTheirPrecompiledSearchForm()
        {
            int admin = AdminJobAndAnotherUser()[0];
            // Job 2 is printed a few days after job 1, outside the range of the search below, so
            // it must not be listed.
            _database.Execute("INSERT INTO Job (JobId, UserId, JobType, DocumentName, DatePrinted) VALUES (2, " + admin + ", 1, 'memo.docx', '2026-11-05 10:00:00')");
            var myJobs = Controller<MyJobsController>();

            // Index turns the start and end date texts, with empty time texts, into the
            // ActiveSearchCriteria that JobList then runs.
            var criteria = ((BrareTra.RALNOTEC.Web.ViewModels.MyJobs.IndexViewModel)((ViewResult)myJobs.Index("2026-11-01", "", "2026-11-02", "")).Model).ActiveSearchCriteria;
            var list = (PartialViewResult)myJobs.JobList(criteria, 0, new PagingInfo { PageSize = 25 });

            Assert.Equal(new object[] { "plan.pdf" }, ((System.Collections.Generic.List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
            // The route names the MyJobs controller before the JobList view is rendered. The
            // rendered form must carry the startDateTime field.
            myJobs.RouteData.Values["controller"] = "MyJobs";
            Assert.Contains("name=\"startDateTime\"", Render(myJobs, "~/Views/MyJobs/JobList.cshtml", new JobWebGridPage()));
        }

        [Fact]
        public void JobIsRenamedAndGivenToAnotherUserInPlace()
        {
            int other = AdminJobAndAnotherUser()[1];

            // The field names "name" and "user" choose what is changed. A user value is the
            // "users_" prefix followed by the user id.
            Assert.True((bool)Field(Controller<JobController>().UpdateInline(1, "name", "plan-final.pdf"), "success"));
            Assert.True((bool)Field(Controller<JobController>().UpdateInline(1, "user", "users_" + other), "success"));

            Assert.Equal("plan-final.pdf", _database.Query("SELECT DocumentName FROM Job WHERE JobId = 1"));
            Assert.Equal(other.ToString(), _database.Query("SELECT UserId FROM Job WHERE JobId = 1"));
            // UserModified takes the signed-in user's name.
            Assert.Equal("admin", _database.Query("SELECT UserModified FROM Job WHERE JobId = 1"));
        }

        [Fact]
        public void JobIsGivenToAGroupInPlace()
        {
            AdminJobAndAnotherUser();

            // A group value uses the same "users_" prefix: "users_4" is stored as GroupId 4.
            Assert.True((bool)Field(Controller<JobController>().UpdateInline(1, "group", "users_4"), "success"));

            Assert.Equal("4", _database.Query("SELECT GroupId FROM Job WHERE JobId = 1"));
        }

        [Fact]
        public void JobsPageCountsAreSetInPlace()
        {
            AdminJobAndAnotherUser();

            // Setting "pages" to 3 writes 3 into both ColorPages and BWPages.
            Assert.True((bool)Field(Controller<JobController>().UpdatePageCounts(1, "pages", "3"), "success"));

            Assert.Equal("3|3", _database.Query("SELECT ColorPages || '|' || BWPages FROM Job WHERE JobId = 1"));
        }

        [Fact]
        public void JobsPriceIsOverriddenFromTheCompanysPricesAndTheOverrideRemoved()
        {
            AdminJobAndAnotherUser();
            // TotalCost starts as 4 × 0.1 + 2 × 0.5 = 1.4, and the company's black-and-white cost
            // is set to 0.05.
            _database.Execute("UPDATE Job SET BWPages = 4, ColorPages = 2, BWUnitCost = 0.1, ColorUnitCost = 0.5, TotalCost = 1.4 WHERE JobId = 1");
            _database.Execute("UPDATE Company SET BWCost = 0.05 WHERE CompanyId = 1");

            // The override form is filled from the company's black-and-white cost per sheet, 0.05.
            var form = (BrareTra.RALNOTEC.Web.ViewModels.Job.PriceOverrideViewModel)((PartialViewResult)Controller<JobController>().UpdatePriceOverrides()).Model;
            Assert.Equal(0.05m, form.BlackAndWhiteCPS);
            // With BWCost 0.25 the total becomes 4 × 0.25 + 2 × 0.5 = 2.00.
            Assert.True((bool)Field(Controller<JobController>().UpdatePriceOverrides(new BrareTra.RALNOTEC.Web.ViewModels.Job.PriceOverrideViewModel { JobIds = "1", BWCost = 0.25m }), "success"));
            Assert.Equal("2.00", _database.Query("SELECT printf('%.2f', TotalCost) FROM Job WHERE JobId = 1"));

            // Removing the override brings the total back to 1.40 and clears BwCostOverride, which
            // COALESCE turns into empty text after the space.
            Assert.True((bool)Field(Controller<JobController>().RemovePriceOverrides("1"), "success"));
            Assert.Equal("1.40 ", _database.Query("SELECT printf('%.2f', TotalCost) || ' ' || COALESCE(BwCostOverride, '') FROM Job WHERE JobId = 1"));
        }

        [Fact]
        public void JobEditRefusesAnUnknownUserABadValueAndAnotherCompanysJob()
        {
            int admin = AdminJobAndAnotherUser()[0];
            _database.Execute("INSERT INTO Job (JobId, CompanyId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (2, 2, " + admin + ", 7, 1, 'theirs.pdf', '2026-11-02 09:00:00')");

            // An unknown user id answers failure, while a value without the "users_" prefix throws
            // ApplicationException.
            Assert.False((bool)Field(Controller<JobController>().UpdateInline(1, "user", "users_999"), "success"));
            Assert.Throws<ApplicationException>(() => Controller<JobController>().UpdateInline(1, "user", admin.ToString()));
            // A job of company 2 throws ArgumentOutOfRangeException, and the row checks after this
            // show that none of these calls changed anything.
            Assert.Throws<ArgumentOutOfRangeException>(() => Controller<JobController>().UpdateInline(2, "name", "mine.pdf"));
            Assert.Equal(admin.ToString(), _database.Query("SELECT UserId FROM Job WHERE JobId = 1"));
            Assert.Equal("theirs.pdf", _database.Query("SELECT DocumentName FROM Job WHERE JobId = 2"));

            // a bulk delete removes the company's job and leaves the other company's
            Assert.Equal(1, (int)Field(Controller<JobController>().BulkJobDelete(new System.Collections.Generic.List<int> { 1, 2 }), "count"));
            // Only the other company's job is left in the table.
            Assert.Equal("theirs.pdf", _database.Query("SELECT group_concat(DocumentName) FROM Job"));
        }

        [Fact]
        public void JobSearchIsSavedOnceAndRunAgain()
        {
            int admin = AdminJobAndAnotherUser()[0];
            // printed on the search's To day, after midnight: the Custom end runs to that day's end
            _database.Execute("INSERT INTO Job (JobId, CompanyId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (2, 1, " + admin + ", 7, 1, 'late.pdf', '2026-11-30 18:30:00')");
            var jobs = Controller<JobController>();
            var search = new JobSearchCriteriaViewModel { Name = "Mine", UserId = admin, RangeType = PADateRangeType.Custom, CustomFromDate = new DateTime(2026, 11, 1), CustomToDate = new DateTime(2026, 11, 30) };

            // The saved criteria's id comes back as "value". Saving the same search a second time
            // answers failure.
            int id = (int)Field(jobs.CreateSearchCriteria(search), "value");
            Assert.False((bool)Field(jobs.CreateSearchCriteria(search), "success"));

            // Edit with a saved search id runs that search and answers with the Index view,
            // holding the user, the end day and the saved name.
            var run = (ViewResult)Controller<JobController>().Edit(id);
            var model = (BrareTra.RALNOTEC.Web.ViewModels.Job.IndexViewModel)run.Model;
            Assert.Equal("Index", run.ViewName);
            Assert.Equal(new object[] { admin, new DateTime(2026, 11, 30), "Mine" }, new object[] { model.Search.User.UserId, model.Search.End, model.SearchCriteriaName });
            // Both jobs fall within the range and are listed with the later one first.
            Assert.Equal(new[] { "late.pdf", "plan.pdf" }, model.SearchResult.Items.Select(j => j.DocumentName));
            // The lookup with "MI" still finds "Mine".
            var list = (JobSearchCriteriasViewModel)((PartialViewResult)Controller<JobController>().GetSavedSearchCriteria("MI")).Model;
            Assert.Equal("Mine", list.SavedFilters.Single().Name);
        }

        [Fact]
        public void JobSearchsTypeaheadFindsUsersAndGroupsByName()
        {
            AdminJobAndAnotherUser();
            _kernel.Get<IGroupService>().Create(new Group { Name = "jsales", Type = PAGroupMembershipType.User });

            // "js" matches the user jsmith and the group jsales. Each item carries its value and a
            // flag for groups, and users are listed before groups.
            var found = Controller<JobController>().UsersAndGroupsTypeahead("js");
            var items = ((System.Collections.IEnumerable)Field(found, "items")).Cast<object>()
                .Select(i => i.GetType().GetProperty("value").GetValue(i) + "/" + i.GetType().GetProperty("isgroup").GetValue(i));
            Assert.Equal(new[] { "jsmith/False", "jsales/True" }, items);
            // the users and the groups found
            Assert.Equal(2, Field(found, "total"));
            // another company's are not searched
            Assert.Throws<ArgumentOutOfRangeException>(() => Controller<JobController>().UsersAndGroupsTypeahead("js", 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => Controller<JobController>().PrintersAndGroupsTypeahead("js", 2));
        }

        [Fact]
        public void JobsCustomFieldValueIsSetInPlace()
        {
            AdminJobAndAnotherUser();
            // Field 4 sits at ListPosition 2, and "customField_2" reaches it by that position. At
            // position 3 there is no field, and the call throws.
            _database.Execute("INSERT INTO CustomField (FieldId, FieldType, Caption, ListPosition, DateModified) VALUES (4, 1, 'Project', 2, CURRENT_TIMESTAMP)");
            _database.Execute("INSERT INTO CustomFieldValue (ValueId, FieldId, Code, Description, DateModified) VALUES (9, 4, 'P9', 'Bridge', CURRENT_TIMESTAMP)");

            Assert.True((bool)Field(Controller<JobController>().UpdateInline(1, "customField_2", "9"), "success"));
            Assert.Equal("9 P9", _database.Query("SELECT ValueId || ' ' || Code FROM JobCustomValue WHERE JobId = 1 AND FieldId = 4"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Controller<JobController>().UpdateInline(1, "customField_3", "9"));

            _database.Execute("INSERT INTO CustomFieldValue (ValueId, FieldId, Code, Description, DateModified) VALUES (10, 4, 'P10', 'Tunnel', CURRENT_TIMESTAMP)");
            var fields = new System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { Position = 2, SelectedValueId = 10 } };
            // CommitCustomFields also picks the field by Position and here changes its value to
            // 10, code P10.
            Assert.True((bool)Field(Controller<JobController>().CommitCustomFields(1, fields), "success"));
            Assert.Equal("10 P10", _database.Query("SELECT ValueId || ' ' || Code FROM JobCustomValue WHERE JobId = 1 AND FieldId = 4"));
        }

        [Fact]
        public void MyJobEventsListsOnlyTheSignedInUsersEvents()
        {
            int[] users = AdminJobAndAnotherUser();
            var jobs = _kernel.Get<IJobService>();
            // One printed event is recorded for each user; the list must hold only the signed-in
            // admin's event.
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = users[0], UserName = "admin", DocumentName = "mine.pdf" });
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = users[1], UserName = "jsmith", DocumentName = "theirs.pdf" });

            var found = (JobEventListViewModel)((ViewResult)Controller<MyJobEventsController>().JobEventList(new PagingInfo { PageSize = 25 })).Model;
            Assert.Equal("mine.pdf", found.Events.Single().DocumentName);
        }
    }
}
