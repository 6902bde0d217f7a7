/*
 * Tests the job data view screens: creating, copying, editing and deleting views through
 * JobDataViewController, and reading them back through MyJobsController's job list and column
 * pickers. Views are created through IJobDataViewService from the kernel and get their columns
 * through the controller, so both paths write the rows the screens later read. Most tests start
 * with AdminJobAndAnotherUser, whose returned array holds the admin's user id at index 0 and a
 * second user's at index 1. Actions that read the custom-field T-SQL are checked only up to the
 * exception naming tbCustomField.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using Ninject;
using Xunit;
using DataViews = BrareTra.RALNOTEC.Web.ViewModels.JobDataView;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job data views, the job grid's column sets.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>A data view of the signed-in user ("admin"), with the columns named added on the screen.</summary>
        private int CreateDataView(string name, params string[] columns)
        {
            // The service call fills in JobDataViewId, which the AddColumn calls then use and the
            // helper returns.
            var view = new JobDataView { Name = name, UserId = _kernel.Get<IUserService>().GetByNetworkName("admin").UserId };
            _kernel.Get<IJobDataViewService>().Create(view);
            var views = Controller<JobDataViewController>();
            // Columns are added one at a time in the order given, and that order is the one later
            // read back; ("Costs", "DocumentName", "TotalCost") gives a view listing DocumentName
            // then TotalCost.
            foreach (string column in columns)
                views.AddColumn(view.JobDataViewId, column);
            return view.JobDataViewId;
        }

        /// <summary>The id of the view the create form makes (0: refused).</summary>
        private static int Created(JobDataViewController views, string name, int copyFromId = 0)
        {
            var form = new DataViews.CreateViewModel { JobDataView = new JobDataView { Name = name }, CopyFromId = copyFromId };
            // The Create action answers with the form view again; its model's NewId carries the
            // created id, which stays 0 when the form is refused.
            return ((DataViews.CreateViewModel)((ViewResult)views.Create(form)).Model).NewId;
        }

        private List<JobDataView> MyDataViews()
        {
            // Lists only the signed-in user's views, in the order the ListViewModel gives.
            return ((DataViews.ListViewModel)((ViewResult)Controller<JobDataViewController>().MyDataViews()).Model).DataViews;
        }

        [Fact]
        public void DataViewIsCreatedWithColumnsAndListedForItsUserOnly()
        {
            int other = AdminJobAndAnotherUser()[1];
            // This view belongs to the other user and has a different column, so the name and
            // column checks below show it is left out of the admin's list.
            _kernel.Get<IJobDataViewService>().Create(new JobDataView { Name = "Theirs", UserId = other, JobColumns = new List<JobColumn> { new JobColumn { ColumnKey = "UserName" } } });
            int costs = CreateDataView("Costs", "DocumentName", "TotalCost");

            // Copying from costs gives a second view with the same two columns, which the
            // Assert.All below checks on both views.
            Assert.NotEqual(0, Created(Controller<JobDataViewController>(), "Costs 2", costs));

            Assert.Equal(new[] { "Costs", "Costs 2" }, MyDataViews().Select(v => v.Name));
            Assert.Equal("admin", ((DataViews.ListViewModel)((ViewResult)Controller<JobDataViewController>().MyDataViews()).Model).AssignedUsers.Single().UserName);
            Assert.All(MyDataViews(), v => Assert.Equal(new[] { "DocumentName", "TotalCost" }, v.JobColumns.Select(c => c.ColumnKey)));

            // a view made with no columns is kept, then given the default ones: their custom fields' T-SQL stops it
            var stopped = Assert.ThrowsAny<System.Exception>(() => Created(Controller<JobDataViewController>(), "Empty"));
            Assert.Contains("tbCustomField", stopped.GetBaseException().Message);
            Assert.Contains("Empty", MyDataViews().Select(v => v.Name));
        }

        [Fact]
        public void DataViewIsRenamedItsColumnsMovedSortedRemovedAndItIsDeleted()
        {
            int other = AdminJobAndAnotherUser()[1];
            // Starts as DocumentName, TotalCost, UserName at positions 0, 1 and 2.
            int id = CreateDataView("Costs", "DocumentName", "TotalCost", "UserName");
            var views = Controller<JobDataViewController>();

            Assert.True((bool)Field(views.UpdateInline(id, "Name", "Cost view"), "success"));
            // Moving position 1 to the far left gives TotalCost, DocumentName, UserName; the sort
            // and remove calls that follow use the new positions, so 0 is TotalCost and 2 is
            // UserName, leaving TotalCost, DocumentName.
            views.ChangeOrder(id, 1, "Far-Left");
            Assert.True((bool)Field(views.ChangeSortDirection(id, PASortDirection.Descending, 0), "success"));
            views.RemoveColumn(id, 2);
            var edited = (DataViews.EditViewModel)((ViewResult)views.Edit(id)).Model;
            Assert.Equal("Cost view", edited.Name);
            Assert.Equal(new[] { "TotalCost", "DocumentName" }, edited.JobColumns.Select(c => c.ColumnKey));
            Assert.Equal(PASortDirection.Descending, edited.JobColumns[0].SortDirection);

            var theirs = new JobDataView { Name = "Theirs", UserId = other };
            _kernel.Get<IJobDataViewService>().Create(theirs);
            // Deleting another user's view has no effect: after both deletes the admin's list is
            // empty while that view is still found by id.
            views.DeleteJobDataView(theirs.JobDataViewId);
            views.DeleteJobDataView(id);
            Assert.Empty(MyDataViews());
            Assert.NotNull(_kernel.Get<IJobDataViewService>().GetById(theirs.JobDataViewId));
        }

        [Fact]
        public void DataViewRefusesNoNameAColumnItDoesNotHaveAndAnotherUsersView()
        {
            int other = AdminJobAndAnotherUser()[1];
            int id = CreateDataView("Costs", "DocumentName");
            var views = Controller<JobDataViewController>();

            // A whitespace-only name is refused, so Created returns 0.
            Assert.Equal(0, Created(views, " "));
            Assert.False((bool)Field(views.UpdateInline(id, "Name", ""), "success"));
            // The view has one column, at position 0, so position 1 does not exist and the sort
            // change is refused.
            Assert.False((bool)Field(views.ChangeSortDirection(id, PASortDirection.Descending, 1), "success"));
            Assert.Equal("Costs", MyDataViews().Single().Name);
            var theirs = new JobDataView { Name = "Theirs", UserId = other };
            _kernel.Get<IJobDataViewService>().Create(theirs);
            // The admin cannot rename another user's view; its stored name stays Theirs.
            Assert.False((bool)Field(views.UpdateInline(theirs.JobDataViewId, "Name", "Mine"), "success"));
            Assert.Equal("Theirs", _kernel.Get<IJobDataViewService>().GetById(theirs.JobDataViewId).Name);
        }

        [Fact]
        public void JobListShowsTheChosenDataViewsColumnsInItsSortOrder()
        {
            int admin = AdminJobAndAnotherUser()[0];
            // Two more jobs for the admin, with 1 and 4 physical pages.
            _database.Execute("INSERT INTO Job (JobId, UserId, JobType, DocumentName, PhysicalPages, DatePrinted) VALUES " +
                "(2, " + admin + ", 1, 'memo.docx', 1, '2026-11-03 10:00:00'), (3, " + admin + ", 1, 'draft.pdf', 4, '2026-11-01 10:00:00')");
            int id = CreateDataView("Pages", "DocumentName", "PhysicalPages");
            // Position 1 is PhysicalPages, so the list sorts by pages ascending and memo.docx (1
            // page) comes before draft.pdf (4 pages).
            Controller<JobDataViewController>().ChangeSortDirection(id, PASortDirection.Ascending, 1);

            var list = (PartialViewResult)Controller<MyJobsController>().JobList(new JobSearchCriteriaViewModel(), id, new PagingInfo { PageSize = 25 });
            Assert.Equal(new[] { "DocumentName", "PhysicalPages" }, ((List<JobColumn>)list.ViewData["Columns"]).Select(c => c.ColumnKey));
            // Rows are JobSearchResult values indexed by column key.
            Assert.Equal(new object[] { "plan.pdf", "memo.docx", "draft.pdf" }, ((List<JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
        }

        [Fact]
        public void JobScreenListsADataViewsColumns()
        {
            AdminJobAndAnotherUser();
            int id = CreateDataView("Pages", "DocumentName", "PhysicalPages");

            var list = (PartialViewResult)Controller<MyJobsController>().AddRemoveColumnsList(id);
            Assert.Equal("Partials/_DataViewColumnsList", list.ViewName);
            Assert.Equal(new[] { "DocumentName", "PhysicalPages" }, ((JobDataView)list.Model).JobColumns.Select(c => c.ColumnKey));
        }

        /// <summary>The columns to add are the job columns (IJobColumnService.ListColumns), whose custom fields its T-SQL (dbo.tbCustomField) reads: SQLite stops it there.</summary>
        [Fact]
        public void JobScreenOffersTheJobColumnsToAddToADataViewUpToTheirTSql()
        {
            AdminJobAndAnotherUser();
            int id = CreateDataView("Pages", "DocumentName");

            var stopped = Assert.ThrowsAny<System.Exception>(() => Controller<MyJobsController>().AddRemoveColumns(id, BrareTra.Web.Infrastructure.NavigationHeaders.Jobs));
            Assert.Contains("tbCustomField", stopped.GetBaseException().Message);
        }

        [Fact]
        public void MyDataViewIsEditedWithItsColumns()
        {
            AdminJobAndAnotherUser();
            int id = CreateDataView("Pages", "DocumentName", "PhysicalPages");

            var page = (ViewResult)Controller<JobDataViewController>().MyDataViewsEdit(id);
            Assert.Equal("MyDataViewsEdit", page.ViewName);
            Assert.Equal(new[] { "DocumentName", "PhysicalPages" }, ((DataViews.EditViewModel)page.Model).JobColumns.Select(c => c.ColumnKey));
        }

        [Fact]
        public void JobScreenListsMyDataViewsWithTheChosenOneActive()
        {
            AdminJobAndAnotherUser();
            CreateDataView("Costs");
            int pages = CreateDataView("Pages");

            // The id passed marks which of the user's views is active; the items follow creation
            // order, so Pages is the second and the active one.
            var list = (PartialViewResult)Controller<MyJobsController>().DataViews(pages);
            var items = (List<DataViews.JobDataViewListItem>)list.Model;
            Assert.Equal(new[] { "Costs", "Pages" }, items.Select(i => i.Text));
            Assert.Equal(new[] { false, true }, items.Select(i => i.Active));
        }

        [Fact]
        public void JobGridReadsADataViewWithItsColumnsAndWhetherItIsItsUsersDefault()
        {
            AdminJobAndAnotherUser();
            int id = CreateDataView("Pages", "DocumentName", "PhysicalPages");
            var views = _kernel.Get<IJobDataViewService>();
            var view = views.GetById(id);
            // Marking the view as default through the service is what DefaultDataView reports
            // below.
            view.IsDefault = true;
            views.Update(view);
            // Sort direction is set on position 1 only, so IsDesending reads false for
            // DocumentName and true for PhysicalPages, while Order runs 1, 2 following the column
            // positions.
            Controller<JobDataViewController>().ChangeSortDirection(id, PASortDirection.Descending, 1);

            var read = Controller<MyJobsController>().GetDataView(id);
            Assert.Equal("Pages", Field(read, "Name"));
            Assert.True((bool)Field(read, "DefaultDataView"));
            // GetDataView's Columns hold items of a type not named here, so their properties are
            // read by reflection.
            var columns = ((System.Collections.IEnumerable)Field(read, "Columns")).Cast<object>().ToList();
            Assert.Equal(new object[] { "DocumentName", "PhysicalPages" }, columns.Select(c => c.GetType().GetProperty("ColumnName").GetValue(c)));
            Assert.Equal(new object[] { 1, 2 }, columns.Select(c => c.GetType().GetProperty("Order").GetValue(c)));
            Assert.Equal(new object[] { false, true }, columns.Select(c => c.GetType().GetProperty("IsDesending").GetValue(c)));
        }

        [Fact]
        public void DataViewIsCopiedThroughTheCreateFormWithItsNameAndColumns()
        {
            int admin = AdminJobAndAnotherUser()[0];
            int costs = CreateDataView("Costs", "DocumentName", "TotalCost");
            var views = Controller<JobDataViewController>();

            // Copying opens the Create form filled from the source: same name, owned by and shared
            // with the admin, with CopyFromId set; posting it as is gives two views named Costs
            // with the same columns.
            var form = (ViewResult)views.CopyJobDataView(costs, BrareTra.Web.Infrastructure.NavigationHeaders.Jobs);
            var copy = (DataViews.CreateViewModel)form.Model;
            Assert.Equal("Create", form.ViewName);
            Assert.Equal("Costs", copy.JobDataView.Name);
            Assert.Equal(admin, copy.JobDataView.BelongsToId);
            Assert.Equal(new[] { admin }, copy.JobDataView.JobDataViewUsers.Select(u => u.UserId));

            Created(views, copy.JobDataView.Name, copy.CopyFromId);
            Assert.Equal(new[] { "Costs", "Costs" }, MyDataViews().Select(v => v.Name));
            Assert.All(MyDataViews(), v => Assert.Equal(new[] { "DocumentName", "TotalCost" }, v.JobColumns.Select(c => c.ColumnKey)));
        }

        [Fact]
        public void DataViewsGridPageListsTheJobsWithTheirPrinterComputerAndDate()
        {
            AdminJobAndAnotherUser();
            // The printer row's Location is what the grid shows as Site, and the ComputerName set
            // on job 1 is what it shows as Computer.
            _database.Execute("INSERT INTO Printer (DeviceId, Name, Host, Location) VALUES (7, 'HP LaserJet', 'srv1', 'Floor 2')");
            _database.Execute("UPDATE Job SET ComputerName = 'PC-17' WHERE JobId = 1");
            int id = CreateDataView("Pages", "DocumentName");

            var page = (DataViews.JobDataViewWebGridPage)((ViewResult)Controller<JobDataViewController>().JobDataViewList(id, new PagingInfo())).Model;
            var row = (DataViews.JobDataViewListViewModel)page.Items.Single();
            // OptionsString carries the view id; the printer column is only checked to contain the
            // printer's name.
            Assert.Equal(new[] { "Floor 2", "PC-17", id.ToString(), new System.DateTime(2026, 11, 2).ToShortDateString() }, new[] { row.Site, row.Computer, row.OptionsString, row.DateCreated });
            Assert.Contains("HP LaserJet", row.Printer);
            // CreateInstance on the precompiled engine checks that the grid view compiles to a
            // page typed on JobDataViewWebGridPage, the model the action returns.
            Assert.IsAssignableFrom<WebViewPage<DataViews.JobDataViewWebGridPage>>(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(JobDataViewController).Assembly).CreateInstance("~/Views/JobDataView/JobDataViewList.cshtml"));
        }

        [Fact]
        public void DataViewsListTheUsersWithAndWithoutAView()
        {
            int[] users = AdminJobAndAnotherUser();
            CreateDataView("Costs", "DocumentName");

            // Index splits users by whether they have a view: only the admin, who created Costs,
            // is assigned, and the other user appears among the unassigned.
            var list = (DataViews.ListViewModel)((ViewResult)Controller<JobDataViewController>().Index()).Model;
            Assert.Equal(new[] { users[0] }, list.AssignedUsers.Select(u => u.UserId));
            Assert.Contains(users[1], list.UnassignedUsers.Select(u => u.UserId));
            Assert.DoesNotContain(users[0], list.UnassignedUsers.Select(u => u.UserId));
        }

        /// <summary>The columns to search are the report columns (SearchAvailableColumns), with the custom fields its T-SQL reads: SQLite stops it there.</summary>
        [Fact]
        public void DataViewColumnSearchRunsUpToTheCustomFieldsTSql()
        {
            AdminJobAndAnotherUser();

            var stopped = Assert.ThrowsAny<System.Exception>(() => Controller<JobDataViewController>().TypeaheadJobColumnSearch(0, "Pages"));
            Assert.Contains("tbCustomField", stopped.GetBaseException().Message);
        }

        /// <summary>A view's column settings are every job column (JobColumnSettings over ListColumns), whose custom fields its T-SQL reads: SQLite stops it there.</summary>
        [Fact]
        public void DataViewColumnSettingsRunUpToTheCustomFieldsTSql()
        {
            AdminJobAndAnotherUser();
            int id = CreateDataView("Pages", "DocumentName");

            var stopped = Assert.ThrowsAny<System.Exception>(() => Controller<JobDataViewController>().ManageColumns(id));
            Assert.Contains("tbCustomField", stopped.GetBaseException().Message);
        }
    }
}
